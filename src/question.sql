CREATE TABLE STAGE (category INTEGER, stage INTEGER, levels_to_unlock INTEGER);
CREATE TABLE QUESTION (category INTEGER, stage INTEGER, level INTEGER, logo_question TEXT);
INSERT INTO STAGE VALUES
(1,1,0),(1,2,3),(1,3,4),(1,4,5),
(2,1,0),(2,2,2),
(3,1,0),(3,2,2),
(4,1,0),(4,2,2),
(5,1,0),(5,2,2),
(6,1,0),(6,2,2),
(7,1,0),(7,2,2),
(8,1,0),(8,2,2);
INSERT INTO QUESTION VALUES
(1,1,1,'sun'),(1,1,2,'moon'),(1,1,3,'star'),(1,2,1,'cloud'),(1,2,2,'rain'),(1,3,1,'snow'),(1,4,1,'wind'),
(2,1,1,'apple'),(2,1,2,'pear'),(2,2,1,'plum'),
(3,1,1,'cat'),(3,1,2,'dog'),(3,2,1,'fox'),
(4,1,1,'car'),(4,1,2,'bus'),(4,2,1,'ship'),
(5,1,1,'ball'),(5,1,2,'net'),(5,2,1,'goal'),
(6,1,1,'drum'),(6,1,2,'harp'),(6,2,1,'horn'),
(7,1,1,'rose'),(7,1,2,'lily'),(7,2,1,'fern'),
(8,1,1,'key'),(8,1,2,'lock'),(8,2,1,'door');
